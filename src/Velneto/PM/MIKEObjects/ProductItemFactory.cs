/*
 * Builds product items for an input source, deciding from configuration whether each item carries
 * product edits and which named edits are stripped from them. Init must run first: it reads a
 * product-tag tree and a workflow tree into two hashtables of ItemConfigData, plus the name of a
 * default product used as a fallback. Each New overload looks up the settings for the product ID
 * and the workflow name, builds or clones the edits, passes a chosen removal list to
 * RemoveEditsFromProductEdits, and stamps the item with the next number from a counter shared by
 * all calls. Dispose disposes any table values that implement IDisposable, then drops both tables
 * and the counter.
 */
using System;
using System.Collections;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Config;

using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ProductDefinitions;

namespace Velneto.PM.MIKEObjects
{
    public class ProductItemFactory : IProductItemFactory, IDisposable
    {
        /// <summary>
        /// Created on first use by the EventLogger property, so it stays null until a lookup logs
        /// an error.
        /// </summary>
        protected LoggingHelper _eventLogger;

        /// <summary>
        /// Source of item numbers for every New call; once Dispose sets it to null, reading
        /// ProductItemID throws.
        /// </summary>
        private ProductItemIDGenerator _productItemIDGenerator;

        /// <summary>
        /// Product settings keyed by the subkey names under ProductTagsList. Before Init (or after
        /// Dispose) this is null, and GetItemConfigData's indexer throws NullReferenceException,
        /// which its catch turns into a logged null result.
        /// </summary>
        private Hashtable _itemConfigData;
        /// <summary>
        /// Workflow settings keyed by the subkey names under Workflows; the entry named "-default-"
        /// serves any workflow without its own key.
        /// </summary>
        private Hashtable _appConfigData;

        /// <summary>
        /// Key in _itemConfigData whose settings serve product IDs that have no entry of their own;
        /// it only works if it matches one of the ProductTagsList subkey names.
        /// </summary>
        private string _defaultProductName;

        #region Setup

        /// <summary>
        /// The first ID handed out is initialProductItemID + 1, because the generator
        /// pre-increments: starting at 100, the first item gets 101, the next 102.
        /// </summary>
        public ProductItemFactory(int initialProductItemID)
        {
            _productItemIDGenerator = new ProductItemIDGenerator(initialProductItemID);
        }

        /// <summary>
        /// A second call finds every field already null and does nothing more.
        /// </summary>
        public void Dispose()
        {
            this._productItemIDGenerator = null;

            if (_itemConfigData != null)
            {
                // Only values implementing IDisposable are disposed; any other value is left to
                // the table clear below.
                IDictionaryEnumerator enumerator = this._itemConfigData.GetEnumerator();

                // clean up all mapping info to make sure the resources are cleaned up.
                while (enumerator.MoveNext())
                {
                    IDisposable disposable = enumerator.Value as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                // After clearing and nulling, later lookups go through the catch paths of the
                // Get*ConfigData methods and return null, so New returns null or fails.
                _itemConfigData.Clear();
                _itemConfigData = null;
            }

            if (_appConfigData != null)
            {
                IDictionaryEnumerator enumerator = this._appConfigData.GetEnumerator();

                // clean up all mapping info to make sure the resources are cleaned up.
                while (enumerator.MoveNext())
                {
                    IDisposable disposable = enumerator.Value as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                _appConfigData.Clear();
                _appConfigData = null;
            }
        }

        /// <summary>
        /// One settings entry. EditsToRemoveOverrideValue is a comma-separated list of edit names,
        /// and Init only fills it when OverrideEditsToRemove is true, so the value never appears
        /// without its flag.
        /// </summary>
        internal class ItemConfigData
        {
            private bool _createProductEdits;
            private bool _overrideEditsToRemove;
            private string _editsToRemoveOverrideValue;

            public ItemConfigData()
            {

            }

            public bool CreateProductEdits
            {
                get { return this._createProductEdits; }
                set { this._createProductEdits = value; }
            }

            public bool OverrideEditsToRemove
            {
                get { return this._overrideEditsToRemove; }
                set { this._overrideEditsToRemove = value; }
            }
            public string EditsToRemoveOverrideValue
            {
                get { return this._editsToRemoveOverrideValue; }
                set { this._editsToRemoveOverrideValue = value; }
            }
        }

        /// <summary>
        /// Each call builds new tables, replacing whatever an earlier call stored. Both loops read
        /// the same three values for every subkey, so the product and workflow entries have an
        /// identical shape.
        /// </summary>
        public void Init(string data)
        {
            _itemConfigData = new Hashtable();
            _appConfigData = new Hashtable();

            //Create the ItemConfigData class here
            //Hash it under the productName

            //First gather client data
            string toRead = "AppObjectsSettings\\ProductItemFactory\\ProductTagsList";
            // Each subkey name becomes a table key; a subkey "P1" is read from
            // "AppObjectsSettings\ProductItemFactory\ProductTagsList\P1".
            string[] keys = Cfg.GetSubKeyNames(toRead);
            foreach (string key in keys)
            {
                bool shouldPerformEdits;
                bool shouldOverrideEditsToRemove;
                string editsToRemove;
                ItemConfigData itemConfigData;

                string toRead2 = toRead + "\\" + key;

                shouldPerformEdits = Cfg.GetBool(toRead2, "Create Product Edits");

                shouldOverrideEditsToRemove = Cfg.GetBool(toRead2, "Override Edits To Remove");
                // Reset for each key so a value read for an earlier key cannot leak into an entry
                // whose override flag is false.
                editsToRemove = null;
                if (shouldOverrideEditsToRemove == true)
                {
                    editsToRemove = Cfg.GetString(toRead2, "Edits To Remove Override Value");
                }

                itemConfigData = new ItemConfigData();
                itemConfigData.CreateProductEdits = shouldPerformEdits;
                itemConfigData.OverrideEditsToRemove = shouldOverrideEditsToRemove;
                itemConfigData.EditsToRemoveOverrideValue = editsToRemove;

                // The indexer overwrites rather than throwing as Add would, so if a name repeats,
                // its last entry wins.
                _itemConfigData[key] = itemConfigData;
            }

            {
                //Then gather workflow data
                string[] keysApp = Cfg.GetSubKeyNames("AppObjectsSettings\\ProductItemFactory\\Workflows");
                // Same reading as the product loop, but the entries go to _appConfigData keyed by
                // workflow name.
                foreach (string key in keysApp)
                {
                    bool shouldPerformEdits;
                    bool shouldOverrideEditsToRemove;
                    string editsToRemove;
                    ItemConfigData itemConfigData;

                    string toRead2 = "AppObjectsSettings\\ProductItemFactory\\Workflows" + "\\" + key;

                    shouldPerformEdits = Cfg.GetBool(toRead2, "Create Product Edits");

                    shouldOverrideEditsToRemove = Cfg.GetBool(toRead2, "Override Edits To Remove");
                    editsToRemove = null;
                    if (shouldOverrideEditsToRemove == true)
                    {
                        editsToRemove = Cfg.GetString(toRead2, "Edits To Remove Override Value");
                    }

                    itemConfigData = new ItemConfigData();
                    itemConfigData.CreateProductEdits = shouldPerformEdits;
                    itemConfigData.OverrideEditsToRemove = shouldOverrideEditsToRemove;
                    itemConfigData.EditsToRemoveOverrideValue = editsToRemove;

                    _appConfigData[key] = itemConfigData;
                }

                // Read after both tables are built; it is only consulted later, in
                // GetItemConfigData.
                _defaultProductName = Cfg.GetString("AppObjectsSettings\\ProductItemFactory", "Default Product Name");
            }
        }
        #endregion Setup


        #region New - Bad name since it doesn't really return a *new* item
        /// <summary>
        /// Requires both a product entry and a workflow entry (each possibly via its default) and
        /// returns null if either is missing. With product edits enabled there are two paths: with
        /// no incoming edits, fresh edits are built and only the workflow override can remove
        /// edits; with incoming edits, a clone is taken and the product override, if set, takes
        /// precedence over the caller's editsToRemove.
        /// </summary>
        public IProductItem New(IInputSource inputSource,
                                string productID,
                                string productDest,
                                string workflowName,
                                Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits productEdits,
                                string[] editsToRemove, ISession session)
        {
            IProductItem item = null;
            Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits workProductEdits = null;
            ProdItemImageEdits workImageEdits = null;

            ItemConfigData itemConfigData = this.GetItemConfigData(productID);
            ItemConfigData appConfigData = this.GetWorkflowConfigData(workflowName);

            //
            //If either is null, that is an error
            //*Any* unknown product should share their settings with default product
            //
            if (itemConfigData == null || appConfigData == null)
            {
                //
                //We need to know that there was an error here.
                //
                return null;
            }

            //Does this item require being flagged as Product Edits?  
            if (itemConfigData.CreateProductEdits == true)
            {
                //Do we have edits on which to base our product edits, or do we need to create a set of empty edits?
                if (productEdits == null)
                {
                    //   This happens for Custom Product (6x6) and when a RecipePrint has not yet been edited (4x6) (not a problem).
                    //   So we'll create an empty product edits and image edits.
                    if (inputSource.Source is ImageSource)
                    {
                        // Fresh edits are only built when the source is an ImageSource; otherwise
                        // workProductEdits stays null and the item carries no edits even though
                        // CreateProductEdits is true.
                        workImageEdits = new ProdItemImageEdits((ImageSource)inputSource.Source, session);

                        workProductEdits = new ProdItemProductEdits(workImageEdits, session);
                        // On this path the caller's editsToRemove is not consulted; only the
                        // workflow override can remove edits.
                        if (appConfigData.OverrideEditsToRemove == true)  
                        {
                            //Must be non-null and non-empty to be used as an override
                            if (appConfigData.EditsToRemoveOverrideValue != null && appConfigData.EditsToRemoveOverrideValue.Length > 0)
                            {
                                // Tokens are not trimmed, so "Crop, Rotate" yields "Crop" and "
                                // Rotate" with its leading space kept as part of the name.
                                string[] tokens = appConfigData.EditsToRemoveOverrideValue.Split(',');
                                this.RemoveEditsFromProductEdits(workProductEdits, tokens);
                            }
                        }
                    }
                }
                else
                {
                    // Removals act on the result of Clone(true), not on the productEdits object
                    // the caller passed in.
                    workProductEdits = productEdits.Clone(true);
                    // The workflow settings are not consulted on this branch. If the override flag
                    // is set but the value is empty, nothing is removed and the caller's list is
                    // also skipped.
                    if (itemConfigData.OverrideEditsToRemove == true)
                    {
                        //Must be non-null and non-empty to be used as an override
                        if (itemConfigData.EditsToRemoveOverrideValue != null && itemConfigData.EditsToRemoveOverrideValue.Length > 0)
                        {
                            string[] tokens = itemConfigData.EditsToRemoveOverrideValue.Split(',');
                            this.RemoveEditsFromProductEdits(workProductEdits, tokens);
                        }
                    }
                    else if (editsToRemove != null)
                    {
                        this.RemoveEditsFromProductEdits(workProductEdits, editsToRemove);
                    }
                }
            }
            else
            {
                workProductEdits = null;	//This is my flag that there really aren't edits here
            }

            // Reading ProductItemID advances the shared counter, so every item gets a distinct,
            // increasing number, including items built with null edits.
            item = new ProductItem(inputSource.Identifier,
                                   workflowName,
                                   workProductEdits,
                                   this.ProductItemID, session);

            item.ProductID = productID;
            item.ProductDestination = productDest;

            return item;
        }

        /// <summary>
        /// Only the product entry is required here; a missing workflow entry is tolerated. Removal
        /// sources are tried in order: the product override, then the workflow override, then the
        /// caller's editsToRemove. The first flag that is set wins even when its value is empty, in
        /// which case nothing is removed.
        /// </summary>
        public IProductItem New(IInputSource inputSource,
                                string productID,
                                string productDest,
                                string workflowName,
                                Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits imageEdits,
                                string[] editsToRemove, ISession session)
        {
            IProductItem item = null;
            Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits workProductEdits = null;

            ItemConfigData itemConfigData = this.GetItemConfigData(productID);
            ItemConfigData workflowConfigData = this.GetWorkflowConfigData(workflowName);

            if (itemConfigData == null)
            {
                return null;
            }

            //Does this item require being flagged as Product Edits?  
            if (itemConfigData.CreateProductEdits == true)
            {
                //
                //We'll create a product edits as well as an image edits
                //And ignore any differences between the client data and the app data
                workProductEdits = new ProdItemProductEdits(imageEdits, session);
                // Set the session in the created ProdItemImageEdits to be used when applying
                // the edits later to the thumbnail.
                ProdItemImageEdits pie = imageEdits as ProdItemImageEdits;
                if (pie != null)
                {
                    // The session is attached to the incoming image edits too, so later
                    // application of the edits to the thumbnail has it.
                    pie.Session = session;
                }

                // Example: the product flag is false, the workflow flag is true with "A,B", and
                // the caller passes {"C"}. The result is that "A" and "B" are removed and "C" is
                // kept.
                if (itemConfigData.OverrideEditsToRemove == true)
                {
                    //Must be non-null and non-empty to be used as an override
                    if (itemConfigData.EditsToRemoveOverrideValue != null && itemConfigData.EditsToRemoveOverrideValue.Length > 0)
                    {
                        string[] tokens = itemConfigData.EditsToRemoveOverrideValue.Split(',');
                        this.RemoveEditsFromProductEdits(workProductEdits, tokens);
                    }
                }
                else if (workflowConfigData != null && workflowConfigData.OverrideEditsToRemove == true)
                {
                    //Must be non-null and non-empty to be used as an override
                    if (workflowConfigData.EditsToRemoveOverrideValue != null && workflowConfigData.EditsToRemoveOverrideValue.Length > 0)
                    {
                        string[] tokens = workflowConfigData.EditsToRemoveOverrideValue.Split(',');
                        this.RemoveEditsFromProductEdits(workProductEdits, tokens);
                    }
                }
                else if (editsToRemove != null)
                {
                    this.RemoveEditsFromProductEdits(workProductEdits, editsToRemove);
                }
            }
            else
            {
                workProductEdits = null;	//This is my flag that there really aren't edits here
            }

            item = new ProductItem(inputSource.Identifier,
                                   workflowName,
                                   workProductEdits,
                                   this.ProductItemID, session);

            item.ProductID = productID;
            item.ProductDestination = productDest;

            return item;
        }
            
        /// <summary>
        /// Lazily creates a single logger named after this factory; there is no locking, so
        /// concurrent first calls may each create one before the field settles.
        /// </summary>
        protected virtual LoggingHelper EventLogger
        {
            get
            {
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("ProductItemFactory");
                }

                return this._eventLogger;
            }
        }
        #endregion Misc Calls - Not Important



        #region Support

        /// <summary>
        /// Looks up the exact product ID first and falls back to the entry under
        /// _defaultProductName. A null productID or a null default name makes the Hashtable indexer
        /// throw ArgumentNullException, which the catch logs, so the method returns null instead of
        /// throwing. Every null result is logged.
        /// </summary>
        private ItemConfigData GetItemConfigData(string productID)
        {
            ItemConfigData itemConfigData = null;

            //Access the item config data to see what to perform
            try
            {
                if (_itemConfigData[productID] != null)
                {
                    itemConfigData = (ItemConfigData)(_itemConfigData[productID]);
                }
                else
                {
                    // If the default name has no entry either, this yields null and the error log
                    // below records it.
                    itemConfigData = (ItemConfigData)(_itemConfigData[_defaultProductName]);
                }
            }
            catch (Exception e)
            {
                EventLogger.LogErr("Exception accessing the product item conig data for product ID = " + productID + ", exception = " + e.Message);
                itemConfigData = null;
            }
            if (itemConfigData == null)
            {
                EventLogger.LogErr("No product item conig data found for product ID = " + productID);
            }

            return itemConfigData;
        }

        /// <summary>
        /// Same lookup pattern as GetItemConfigData, but the fallback key is the literal
        /// "-default-" instead of a configured name.
        /// </summary>
        private ItemConfigData GetWorkflowConfigData(string workflow)
        {
            ItemConfigData appConfigData = null;

            //Access the app config data to see what to perform
            try
            {
                if (_appConfigData[workflow] != null)
                {
                    appConfigData = (ItemConfigData)(_appConfigData[workflow]);
                }
                else
                {
                    appConfigData = (ItemConfigData)(_appConfigData["-default-"]);
                }
            }
            catch (Exception e)
            {
                EventLogger.LogErr("Exception accessing the product item config data for workflow = " + workflow + ", exception = " + e.Message);
                appConfigData = null;
            }
            if (appConfigData == null)
            {
                EventLogger.LogErr("No product item conig data found for workflow = " + workflow);
            }

            return appConfigData;
        }

        /// <summary>
        /// Each read returns a new identifier and advances the counter, so this property has a side
        /// effect and must be read exactly once per item.
        /// </summary>
        private ProductItemIdentifier ProductItemID
        {
            get
            {
                ProductItemIdentifier productItemID = null;

                if (this._productItemIDGenerator != null)
                {
                    // The lock makes the increment and the read a single step among concurrent New
                    // calls, so two items cannot receive the same number.
                    lock (this._productItemIDGenerator)
                    {
                        productItemID = this._productItemIDGenerator.ProductItemID;
                    }
                }
                else
                {
                    throw new Exception("ProductItemFactory:New - No class to use in computing a product item ID");
                }

                return productItemID;
            }
        }

        /// <summary>
        /// Does nothing when pe is null, which happens when CreateProductEdits is false or the
        /// source was not an ImageSource. Plain ProductEdits have each named edit removed from
        /// their chain; ProdItemProductEdits instead have the named helpers dropped, both from
        /// themselves and from their Supplier when that is a ProdItemImageEdits.
        /// </summary>
        protected void RemoveEditsFromProductEdits(Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits pe, string[] editsToRemove)
        {
            if (pe == null)
            {
                return ;
            }

            ProdItemProductEdits productItemProductEdits = pe as ProdItemProductEdits;

            if (productItemProductEdits == null)
            {
                // Callers only pass non-null arrays; a name that is not in the chain is skipped.
                for (int i = 0; i < editsToRemove.Length; i++)
                {
                    //Using the overloaded function EditIsInChain rather than EditIsInChainEx as the overloaded function only checks to see if the edit selected exists in the edit chain and returns with true or false 
                    //where as EditIsInChainEx caters to sharpness, which returns if the edit chain contains an applied Sharpness Edit as well as enabled edits
                    if (pe.EditIsInChain(editsToRemove[i]))
                    {
                        // Each removal runs inside its own BeginEdit/EndEdit pair for that edit
                        // name.
                        pe.BeginEdit(editsToRemove[i], false);
                        pe.RemoveEdit();
                        pe.EndEdit(true);
                    }
                }
            }
            else
            {
                // The helpers are removed from both the product level and the image level so the
                // two stay consistent.
                productItemProductEdits.RemoveEditHelpers(editsToRemove);
                ProdItemImageEdits imageEdits = productItemProductEdits.Supplier as ProdItemImageEdits;

                if (imageEdits != null)
                {
                    imageEdits.RemoveEditHelpers(editsToRemove);
                }

                //Assuming that it suffices to merely remove the helpers without removing
                //the actual BaseImageEditors from edit chains.
            }
        }

        #endregion Supporting Methods

        /// <summary>
        /// Plain counter with no locking of its own; callers are expected to lock on the instance,
        /// as ProductItemID does.
        /// </summary>
        internal class ProductItemIDGenerator
        {
            public ProductItemIDGenerator(int initialProductItemID)
            {
                this._currentProductItemID = initialProductItemID;
            }

            public ProductItemIdentifier ProductItemID
            {
                get
                {
                    return new ProductItemIdentifier(++this._currentProductItemID);
                }
            }

            /// <summary>
            /// Holds the last number handed out, or the starting value before the first read.
            /// </summary>
            private int _currentProductItemID;
        }
    }
}
