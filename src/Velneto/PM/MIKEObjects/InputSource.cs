using System;
using System.Collections;
using Velneto.RetailPlatform.Input;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Class InputSource implements the IInputSource interface. It is a serializable object that
	/// is part of the MIKE Navigation Engine state that is saved in the checkpointing process.
	/// </summary>
	[Serializable]
    public class InputSource : IInputSource, ICheckpointObjectSupport, IDisposable
    {
        private InputSourceIdentifier _inputSourceID;
        [NonSerialized]
        private ISession _session;
        [NonSerialized]
        protected static LoggingHelper _eventLogger;
        private ArrayList _productItemIDs;
        private ISource _source;
        private string _workflowName;
        private string _collectionName;
        private bool _allowReuse = true; 
        private DateTime _timestamp = DateTime.Now;
		private Hashtable _clientData;

		/// <summary>
		/// </summary>
		/// <param name="Source"></param>
		/// Is the input source from the capture interface
        /// <param name="WorkflowName"></param>
		/// Is the workflow name this input source pertains to
        /// <param name="CollectionName"></param>
		/// Is the collection name this input source is part of
        /// <param name="allowReuse"></param>
        /// <param name="InputSourceID"></param>
        /// <param name="Session"></param>
        public InputSource(ISource Source, string WorkflowName, string CollectionName, bool allowReuse, InputSourceIdentifier InputSourceID, ISession Session)
        {
            _workflowName = WorkflowName;
            _collectionName = CollectionName;
            _allowReuse = allowReuse;
            _source = Source;
            _inputSourceID = InputSourceID;
            _session = Session;
            _productItemIDs = new ArrayList();
			_clientData = new Hashtable();
		}

        public void Dispose()
        {
            _productItemIDs = null;

            IDisposable disp = _source as IDisposable;

            if (disp != null)
            {
                disp.Dispose();
            }
        
            _source = null;

			if ( _clientData != null )
			{
				foreach (object datum in _clientData.Values)
				{
					IDisposable disposable = datum as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}

				_clientData.Clear();
				_clientData = null;
			}
        }

		/// <summary>
		/// Get the InputSourceIdentifier for the InputSource
		/// </summary>
		public InputSourceIdentifier Identifier
        {
            get
            {
                return _inputSourceID;
            }
        }

		/// <summary>
		/// Get the ISource the input source references
		/// </summary>
		public ISource Source
        {
            get
            {
                return _source;
            }
        }

        public ISession Session
        {
            get
            {
                return _session;
            }
        }

		/// <summary>
		/// Get the workflow name for the input source
		/// </summary>
		public string WorkflowName
        {
            get 
            {   
                return(_workflowName);
            }
        }

        /// <summary>
		/// Get the collection name for the input source
        /// </summary>
        public string CollectionName
        {
            get
            {
                return _collectionName;
            }
        }

        public bool AllowReuse
        {
            get
            {
                return _allowReuse;
            }
        }

        public long Timestamp
        {
            get
            {
                return _timestamp.Ticks;
            }
        }
		/// <summary>
		/// Add a product item ID to the input source.
		/// </summary>
		/// <param name="itemID"></param>
		public void AddProductItemID(ProductItemIdentifier itemID)
        {
            if (_productItemIDs.Contains(itemID))
            {
                EventLogger.LogErr("AddProductItemID - item ID " + itemID.ItemID.ToString() + " already is associated with this object");
                return;
            }
            if (_productItemIDs.Count > 0)
            {
                if (_allowReuse == false)
                {
                    throw new Exception("InputSource:AddProductItem - The input source is already associated with a product item and the re-use attibute is false");
                }
            }
            _productItemIDs.Add(itemID);
        }

		/// <summary>
		/// Remove a product item ID from the input source.
		/// </summary>
		/// <param name="itemID"></param>
		public void RemoveProductItemID(ProductItemIdentifier itemID)
        {
            if (!_productItemIDs.Contains(itemID))
            {
                EventLogger.LogErr("RemoveProductItemID - item ID " + itemID.ItemID.ToString() + " is not associated with this object");
                return;
            }
            _productItemIDs.Remove(itemID);
        }

		/// <summary>
		/// Get number of product item IDs associated with the input source
		/// </summary>
		public int NumberOfProductItems
        {
            get
            {
                return(_productItemIDs.Count);
            }
        }


		/// <summary>
		/// indexer
		/// </summary>
		public virtual ProductItemIdentifier this[int index]
        {
            get
            {
                ProductItemIdentifier itemID = null;

                if (index >= 0 && index < this.NumberOfProductItems)
                {
                    itemID = new ProductItemIdentifier(((ProductItemIdentifier)_productItemIDs[index]).ItemID);
                }
                else
                {
                    throw new Exception("InputSource get indexer - Index value " + index.ToString() + " is invalid for the input source which has " + this.NumberOfProductItems.ToString() + " item IDs associated with it");
                }

                return itemID;
            }
        }
		/// <summary>
		/// Returns an array of the product items associated with the input source.
		/// </summary>
		/// <returns></returns>
		public IProductItem[] GetProductItems()
        {
            IProductItem[] productItems = new IProductItem[_productItemIDs.Count];

            for (int productIndex = 0; productIndex < _productItemIDs.Count; productIndex++)
            {
                productItems[productIndex] = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[productIndex]);
            }

            return productItems;
        }
		/// <summary>
		/// Get the number of product items associated with input source.
		/// </summary>
		public int ProductItems
        {
            get
            {
                return(_productItemIDs.Count);
            }
        }
		/// <summary>
		/// Get the most recently edited product item for the input source. Return null if
		/// none of the product items have been edited.
		/// </summary>
		/// <returns></returns>
		public IProductItem MostRecentlyEditedProductItem()
        {
            IProductItem productItem = null;

            if (_productItemIDs.Count > 0)
            {
                int index = -1;
                long timestamp = 0;

                for (int i = 0; i < _productItemIDs.Count; i++)
                {
                    IProductItem2 itemi = (IProductItem2)GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]);

                    if (itemi.HasItemDataSupplier)
                    {
                        if (itemi.LastAppliedEditTimestamp >= timestamp)
                        {
                            index = i;
                            timestamp = itemi.LastAppliedEditTimestamp;
                        }
                    }
                }

                if (index >= 0)
                {
                    productItem = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[index]);
                }
                else
                {
                    productItem = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[_productItemIDs.Count - 1]);
                }
            }

            return productItem;
        }   
        public void DeleteCopiedInputSourceFile()
        {
            if (this.Source.CopiedFileName != null)
            {
                try
                {
                    string fileName = this.Source.CopiedFileName;
                    // delete the file
                    this.Source.DeleteCopiedFile();
                    EventLogger.LogDebug("DeleteInputSourceFile - deleted file with name " + fileName);
                }
                catch (Exception exc)
                {
                    EventLogger.LogErr("DeleteInputSourceFile - exception when deleting file with name " + this.Source.CopiedFileName + ", exception = " + exc.ToString());
                }
            }
        }
		/// <summary>
		/// Returns a Hashtable that clients can use to store data associated with the
		/// InputSource.
		/// </summary>
		public Hashtable ClientData
		{
			get
			{
				return _clientData;
			}
		}

        #region ICheckpointObjectSupport Members
		/// <summary>
		/// Do nothing for now.
		/// </summary>
        public void PrepareForCheckpoint()
        {

        }
		/// <summary>
		/// Restores the session reference and drops the IDs of product items that no longer exist.
		/// </summary>
		/// <param name="session"></param>
		public void CheckpointRestoreSanityCheck(ISession session)
        {
            _session = session;

            // Make sure the product items are still there
            ArrayList piDelList = new ArrayList();

            for (int ix = 0; ix < _productItemIDs.Count; ix++)
            {
                IProductItem item = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[ix]);

                if (item == null)
                {
                    piDelList.Add(_productItemIDs[ix]);
                }
            }

            for (int ix = 0; ix < piDelList.Count; ix++)
            {
                RemoveProductItemID((ProductItemIdentifier)piDelList[ix]);
            }

        }
        #endregion
		/// <summary>
		/// Protected access to the Logging Helper instance
		/// </summary>
		protected virtual LoggingHelper EventLogger
		{
			get
			{
				if (_eventLogger == null)
				{
					_eventLogger = new LoggingHelper("InputSource");
				}
				return (_eventLogger);
			}
		}

        private IProductItem GetProductItemFromID(ProductItemIdentifier productItemID)
        {
            IProductItem productItem = null;

            try
            {
                IConvertIDToObject convertIDToObject = (IConvertIDToObject)_session.GetBusinessObject("mike");
                productItem = convertIDToObject.ConvertProductItemID(productItemID);
            }
            catch (Exception exc)
            {
                throw new Exception("InputSource:GetProductItemFromID - exception accessing the IConvertIDToObject object from the session", exc);
            }

            return productItem;
        }

    }
}
