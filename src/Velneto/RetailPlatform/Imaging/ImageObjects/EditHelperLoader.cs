/*
 * Builds edit-helper objects from configuration and, for a given image chain, returns the helpers
 * that succeed in loading edit data from it. On first use, Init creates one helper for each subkey
 * under "Edits" and sorts it into an image-edit list or a product-edit list. LoadEditHelpers runs
 * under a single static lock. It points the scratch holder at the chain and fetches the business
 * object's edit-operations collection. It can narrow the helpers to names listed in the chain's
 * "EditHelperList" tramp data, then asks each helper to load itself. Each helper that loads is
 * handed to the caller keyed by name and replaced in the shared list with a fresh instance.
 */
using System;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class EditHelperLoader
    {
        public static System.Collections.SortedList LoadEditHelpers( object chain,
                                                                     IMXIMAGECHAINHOLDERLib.IImxImgChain2 scratchHolder,
                                                                     bool bImageEdits,      // if false, these are product edits
                                                                     IImageSource src,
                                                                     object order,
                                                                     object busObj,
                                                                     IImageDataSupplier supplier
                                                                   )
        {
            // The lock covers the one-time Init and every read and swap of the shared helper
            // lists, so concurrent callers never share a helper that is holding edit data.
            lock( mutex )
            {
                if( bFirstTime )
                {
                    Init();
                }

                // The chain must be set on the scratch holder before any helper reads from it
                // through LoadFromChain below.
                scratchHolder.SetChain(chain);
                BusinessObjects.IRowCollectionBase editOpsOnImageCollection = null;

                try
                {
                    // Rows are fetched only when the child collection is not already a
                    // get-all-rows collection.
                    editOpsOnImageCollection = (BusinessObjects.IRowCollectionBase) ((BusinessObjects.IRow)busObj).GetChild( "EditOpsOnImageCollection" );
                    if( !editOpsOnImageCollection.IsGetAllRowsCollection )
                    {
                        editOpsOnImageCollection.GetRows( false );
                    }
                }
                catch (Exception e)
                {
                    // Ok if Image does not have EditOpsOnImageCollection. Its okay if:
                    String busName = ((BusinessObjects.IBusinessObj)busObj).Name;
                    // Names are compared case-insensitively. For business objects other than these
                    // two, the error is ignored and helpers receive whatever
                    // editOpsOnImageCollection holds at that point, which may be null.
                    if (0 == String.Compare(busName, "ImageNode", true))
                    {
                        throw e;
                    }
                    if (0 == String.Compare(busName, "ImageRendition", true))
                    {
                        throw e;
                    }
                }


                // Figure out the names of the edits we are interested in....
                ArrayList helpers = imageEditHelpers;
                if( bImageEdits == false )
                {
                    helpers = productEditHelpers;
                }

                SortedList helpersLoaded = new System.Collections.SortedList(helpers.Count);

                // A null result means no list was found and every helper is tried. An empty array
                // means the chain asks for no helpers, so an empty SortedList is returned at once.
                string[] helpersToLookFor = KnownHelpersToLoad(chain);
                if (null != helpersToLookFor && 0 == helpersToLookFor.Length)
                    return helpersLoaded;       // No edits of interest
                
                // Int32.MaxValue only stands in when helpersToLookFor is null, and the count is
                // then never consulted.
                int iToLookForCount    = ((null == helpersToLookFor) ? Int32.MaxValue : helpersToLookFor.Length);
                int iCurrHelper;
                
                for(iCurrHelper = 0; iCurrHelper < helpers.Count; ++iCurrHelper )
                {
                    // Only objects implementing both IImageEditHelper3 and IImageEditHelper are
                    // considered; any other entry in the list is skipped.
                    IImageEditHelper3 helper3 = helpers[iCurrHelper] as IImageEditHelper3;
                    if (null != helper3)                    
                    {
                        IImageEditHelper helper = helper3 as IImageEditHelper;
                        
                        if (null != helper)
                        {
                            string name = helper.Name;
                         
                            if( null != helpersToLookFor )
                            {
                                // Once every requested name has been matched, the remaining
                                // helpers cannot be wanted, so the scan stops early.
                                if( 0 == iToLookForCount )
                                {
                                    break;      // All done looking for those edits of interest
                                }
                                bool bFound = false;
                                // Names are matched by exact, case-sensitive string equality, and
                                // the entries from Split are not trimmed.
                                for( int iToLookFor = 0; iToLookFor < iToLookForCount && !bFound; ++iToLookFor )
                                {
                                    if( helpersToLookFor[iToLookFor] == name )
                                    {
                                        bFound = true;
                                        // A match is removed by moving the last live entry into
                                        // its slot and shrinking the count. For example, with
                                        // [A,B,C] and a match on B, the count drops to 2 and the
                                        // array becomes [A,C,null], so each requested name is
                                        // matched at most once.
                                        iToLookForCount--;
                                        helpersToLookFor[iToLookFor] = helpersToLookFor[iToLookForCount];
                                        helpersToLookFor[iToLookForCount] = null;
                                    }
                                }
                                if( !bFound )
                                {
                                    continue;       // Don't care about this edit
                                }
                            }
                            IImageEditHelper5 helper5 = helper3 as IImageEditHelper5;
                            if (null != helper5)
                            {
                                // The supplier is set before LoadFromChain so the helper can use
                                // it while loading. Fresh replacement instances are created with a
                                // null supplier and get it here on their next use.
                                helper5.ImageDataSupplier = supplier;
                            }
                            if( helper3.LoadFromChain( scratchHolder, src, order, busObj, editOpsOnImageCollection ) )
                            {
                                helper.InChain = true;
                                // SortedList.Add throws if the same name is already a key, and the
                                // returned list is ordered by helper name.
                                helpersLoaded.Add( name, helper );
                                // Swap out this instance for a fresh one since this one is now holding edit data.
                                helpers[iCurrHelper] = CreateEditHelper(name, null);
                            }
                        }
                    }
                }

                return helpersLoaded;
            }
        }

        ///////////////////////////////////////////////////////////////////////////////
        private static void Init()
        {
            // A second guard, so Init does nothing once the lists exist.
            if( !bFirstTime )
            {
                return;
            }
            imageEditHelpers   = new ArrayList();
            productEditHelpers = new ArrayList();

            // A subkey whose IsImageEdit value is missing counts as a product edit, because
            // GetBool defaults to false.
            string[] edits = Cfg.GetSubKeyNames( "Edits" );
            foreach( string name in edits )
            {
                object helper = CreateEditHelper(name, null);

                if( Cfg.GetBool( "Edits\\" + name, "IsImageEdit", false ) )
                {
                    imageEditHelpers.Add( helper );
                }
                else
                {
                    productEditHelpers.Add( helper );
                }
            }        
            // The flag is cleared only after every helper has been created. If CreateEditHelper
            // throws partway through, the next call runs Init again and builds both lists from
            // scratch.
            bFirstTime = false;
        }

        ///////////////////////////////////////////////////////////////////////////////
        private static object CreateEditHelper(string name, IImageDataSupplier supplier)
        {
            if (null == name || 0 == name.Length)
            {
                throw new Exception("null or empty string passed to EditHelperLoader.CreateEditHelper");
            }            
            string realName = "Edits\\" + name;

            // The helper's .NET type name comes from the HelperDataType value under Edits\name. A
            // missing value, an unresolvable type or a failed creation each raise an exception
            // that names the helper.
            string typeName = Cfg.GetString( realName, "HelperDataType" );
            if( null == typeName || 0 == typeName.Length )
            {
                throw new Exception( "Config value " + realName + "\\HelperDataType is null or empty" );
            }
            Type   type = Type.GetType( typeName );
            if ((Type)null == type)
            {
                throw new Exception("While in EditHelperLoader.CreateEditHelper, System.Type.GetType(\"" + typeName + "\") returned null (edit helper name = \"" + name + "\")");
            }
            // Passing true lets Activator use a non-public parameterless constructor.
            Object obj = Activator.CreateInstance( type, true );
            if( null == obj )
            {
                throw new Exception( "While in EditHelperLoader.CreateEditHelper, failed to create object of type \"" + typeName + "\" (edit helper name = \"" + name + "\")" );
            }
            // An object that is not an IImageEditHelper is still returned, just without the Init
            // call.
            IImageEditHelper helper = obj as IImageEditHelper;
            if (null != helper)
            {
                helper.Init(name, supplier);
            }
            
            return obj;
        }

        ///////////////////////////////////////////////////////////////////////////////
        // Look at chain tramp data to see if a list of specific helpers we are supposed to load is embedded
        // Note:  Do not use anything in this method that depends on <s>this</s> instance of DCT.
        private static String[] KnownHelpersToLoad(Object chain )
        {
            // Returns null when the chain is null, does not expose tramp data, lacks the key or
            // holds a non-string value, and also when any call throws. Otherwise it returns the
            // comma-separated names, or an empty array for an empty string.
            try
            {
                if (null != chain)
                {
                    IMXCOMFILESINKCTRLLib.IImxTrampData trampSrc = chain as IMXCOMFILESINKCTRLLib.IImxTrampData;
                    if (null != trampSrc)
                    {
                        bool bKeyFound = false;
                        trampSrc.ContainsKey("EditHelperList", ref bKeyFound);
                        if (bKeyFound)
                        {
                            Object trampVal = null;
                            trampSrc.GetTrampData("EditHelperList", ref trampVal);  // Doco incorrectly says returns a Boolean.  Maybe in a later SDK version?
                            String edtHlprLst = trampVal as String;
                            if (null != edtHlprLst)
                            {
                                if (0 == edtHlprLst.Length)
                                {
                                    return new String[0];
                                }
                                return edtHlprLst.Split(',');
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Swallow and continue.  Turn on tracing if you need to troubleshoot something at the beginning of a chain.
            }
    
            return null;
        }

        private static object mutex = new object();

        /// <summary>
        /// The flag and both lists are written only inside Init and are read under the mutex.
        /// </summary>
        private static bool       bFirstTime         = true;
        private static ArrayList  imageEditHelpers   = null;
        private static ArrayList  productEditHelpers = null;
    }
}
