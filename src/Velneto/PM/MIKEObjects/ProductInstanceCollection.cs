using System;
using System.Collections;
using System.Collections.Specialized;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Input;
using Velneto.PM.Common.Session;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Class ProductInstanceCollection implement the ICheckpointObjectSupport interface. 
	/// This class is used by the checkpointing mechanism in MIKE to save the state of
	/// ProductInstanceCollection objects contained in the MIKE Engine.
	/// </summary>
	[Serializable]
    public class ProductInstanceCollection : IProductInstanceCollection, IProductOrderSequenceMgmt, ICheckpointObjectSupport, IDisposable
    {
        private OrderedDictionary _productInstanceCollection;

        private bool _keepCartInOrder;
        public ProductInstanceCollection()
        {
            // NOTE: This class assumes order is important in the collection. That is instances are added in the insertion order. 
            _productInstanceCollection = new OrderedDictionary();

        }

        public void Dispose()
        {
            for (int productCount = 0; productCount < _productInstanceCollection.Count; productCount++)
            {
                IDisposable disp = _productInstanceCollection[productCount] as IDisposable;
                if (disp != null)
                {
                    disp.Dispose();
                }
            }
            _productInstanceCollection = null;
        }

		/// <summary>
		/// Adds an instance to the collection. An exception is thrown if the instance
		/// already exists in the collection.
		/// </summary>
		/// <param name="instance">Product instance to add.</param>
		public void AddInstance(IProductInstance instance)
        {
            if (this[instance.Identifier] == null)
            {
                instance.ProductOrderSequenceManager = this;
                _productInstanceCollection.Add(instance.Identifier.InstanceID.ToString(), instance);
            }
            else
            {
                throw new Exception("ProductInstanceCollection:AddProduct - product instance is already in the collection");
            }
        }

		/// <summary>
		/// Removes the <paramref name="instanceToRemove"/>. An exception is thrown if the
		/// <paramref name="instanceToRemove"/> is not found in the collection.
		/// </summary>
		/// <param name="instanceToRemove"></param>
		public void RemoveInstance(IProductInstance instanceToRemove)
        {
            int index = this.FindInstance(instanceToRemove);

            if (index >= 0)
            {
                instanceToRemove.ProductOrderSequenceManager = null;
                _productInstanceCollection.RemoveAt(index);
            }
            else
            {
                throw new Exception("ProductInstanceCollection:RemoveProduct - product instance is not in the collection");
            }
        }

		/// <summary>
		/// Searches the collection for the <see cref="IProductInstance"/> 
		/// <paramref name="instanceToFind"/>.
		/// </summary>
		/// <param name="instanceToFind"></param>
		/// <returns>Index of the <paramref name="instanceToFind"/> if it is found in the 
		/// collection. -1 if the <paramref name="instanceToFind"/> is not found.</returns>
		public int FindInstance(IProductInstance instanceToFind)
        {
			int index = -1;

            for (int i = 0; i < _productInstanceCollection.Count; i++)
            {
                if (((IProductInstance)_productInstanceCollection[i]).Identifier.Equals(instanceToFind.Identifier))
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

		/// <summary>
		/// Insert <paramref name="newInstance"/> into the collection at the position specified
		/// by the <paramref name="index"/>. An exception is thrown if the <paramref name="newInstance"/>
		/// is already in the collection.
		/// </summary>
		/// <param name="newInstance"></param>
		/// <param name="index"></param>
		public void InsertInstance(IProductInstance newInstance, int index)
        {
            if (this[newInstance.Identifier] == null)
            {
                newInstance.ProductOrderSequenceManager = this;
                _productInstanceCollection.Insert(index, newInstance.Identifier.InstanceID.ToString(), newInstance);
            }
            else
            {
                throw new Exception("ProductInstanceCollection:InsertInstance - product instance is already in the collection");
            }
        }

		/// <summary>
		/// Insert the <paramref name="newProduct"/> into the collection after or before
		/// the <paramref name="existingProduct"/> depending upon the value of <paramref name="insertAfter"/>. 
		/// An exception is thrown if the <paramref name="existingProduct"/> is not found in the collection
		/// or if <paramref name="newProduct"/> is already in the collection.
		/// </summary>
		/// <param name="existingProduct"></param>
		/// <param name="newProduct"></param>
		/// <param name="insertAfter"></param>
		public void InsertInstance(IProductInstance existingProduct, IProductInstance newProduct, bool insertAfter)
        {
            if (this[newProduct.Identifier] == null)
            {
                int existingIndex = this.FindInstance(existingProduct);

                if (existingIndex >= 0)
                {
                    newProduct.ProductOrderSequenceManager = this;
                    if (insertAfter)
                    {
                        int insertIndex = existingIndex + 1;

                        if (insertIndex < _productInstanceCollection.Count)
                        {
                            _productInstanceCollection.Insert(insertIndex, newProduct.Identifier.InstanceID.ToString(), newProduct);
                        }
                        else
                        {
                            _productInstanceCollection.Add(newProduct.Identifier.InstanceID.ToString(), newProduct);
                        }
                    }
                    else
                    {
                        _productInstanceCollection.Insert(existingIndex, newProduct.Identifier.InstanceID.ToString(), newProduct);
                    }
                }
                else
                {
                    throw new Exception("ProductInstanceCollection:InsertProduct - product instance is not in the collection");
                }

            }
            else
            {
                throw new Exception("ProductInstanceCollection:InsertInstance - product instance is already in the collection");
            }
        }


		/// <summary>
		/// Returns array of IProductInstance in the collection for the specified <paramref name="productID"/> and <paramref name="workflowName"/>.
		/// </summary>
		/// <param name="productID"></param>
		/// <param name="workflowName"></param>
		/// <returns>null if none are found.</returns>
		public IProductInstance[] GetInstances(string productID, string workflowName)
        {
            ArrayList list = new ArrayList(); 

            bool useProductID = false;
            bool useWorkflowName = false;

            if(productID != null && productID.Length > 0)
                useProductID = true;

            if(workflowName != null && workflowName.Length > 0)
                useWorkflowName = true;

            for (int i = 0; i < _productInstanceCollection.Count; i++)
            {
                // NOTE: casting may cause exception if object in the collection is not an
                // IProductInstance
                IProductInstance pi = (IProductInstance)_productInstanceCollection[i];

                if( (useProductID && productID.Equals(pi.ProductID)) || useProductID == false)
                {
                    if( (useWorkflowName && workflowName.Equals(pi.WorkflowName)) || useWorkflowName == false)
                        list.Add(pi);
                }
            }

            return (IProductInstance[])list.ToArray(typeof(IProductInstance));
        }


		/// <summary>
		/// Returns an array of IProductInstance that use input sources in the array of 
		/// IinputSource objects passed in.
		/// </summary>
		/// <param name="inputSourceCollection"></param>
		/// <param name="allInputsFromCollection"></param>
		/// <returns>Array of IProductInstance, empty array if none are found that use 
		/// the input sources.</returns>
		/// <remarks>If allInputsFromCollection is false, then a product instance is  returned if any of its product items
		/// uses one of the input sources in the collection. If allInputsFromCollection is true, then all of the product items of
		/// the product instance must use sources in the collection before the IProductInstance is returned.</remarks>
		public IProductInstance[] GetInstancesUsingInputSources(IInputSourceCollection inputSourceCollection, bool allInputsFromCollection)
        {
			ArrayList list = new ArrayList();
			bool foundInput = false;
			bool allFromList = false;

			for (int i = 0; i < _productInstanceCollection.Count; i++)
			{
				// NOTE: casting may cause exception if object in the collection is not an
				// IProductInstance
				IProductInstance instance = _productInstanceCollection[i] as IProductInstance;
				foundInput = false;
				allFromList = true;
				foreach (IProductItem item in instance.GetProductItems())
				{
					// does the item use one of the collection input sources?
					if (inputSourceCollection[item.InputSource.Identifier] != null)
					{
						foundInput = true;
					}
					else
					{
						allFromList = false;
					}
				}

					if (foundInput)
					{
						if (allInputsFromCollection == false || (allInputsFromCollection == true && allFromList != false))
						{
							// add the ProductInstance to the array if it is not already in the array
							bool addProduct = true;

							for (int j = 0; j < list.Count; j++)
							{
								if (((IProductInstance)list[j]).Identifier.Equals(instance.Identifier))
								{
									addProduct = false;
									break;
								}
							}

							if (addProduct)
								list.Add(instance);
						}
					}
			}

			return (IProductInstance[])list.ToArray(typeof(IProductInstance));
        }
        /// <summary>
        /// return all the selected instances
        /// </summary>
        /// <returns></returns>
        public IProductInstance[] GetSelectedInstances()
        {
            ArrayList list = new ArrayList();

            for (int i = 0; i < _productInstanceCollection.Count; i++)
            {
                IProductInstance instance = _productInstanceCollection[i] as IProductInstance;

                if ((instance.Quantity > 0) && (instance.AllowProductInShoppingCart == true))
                {
                    list.Add(_productInstanceCollection[i]);
                }
            }

            return (IProductInstance[])list.ToArray(typeof(IProductInstance));
        }
		/// <summary>
		/// Gets the number of instances in the collection.
		/// </summary>
		public int NumberOfInstances
        {
            get
            {
                return _productInstanceCollection.Count;
            }
        }
		/// <summary>
		/// indexer
		/// </summary>
		public IProductInstance this[int index]
        {
            get
            {
                IProductInstance instance = null;


                if (index < _productInstanceCollection.Count)
                {
                    instance = (IProductInstance)_productInstanceCollection[index];
                }
                else
                {
                    throw new Exception("ProductInstanceCollection:int indexer - index is out of range for the collection");
                }
                return instance;
            }
        }

        /// <summary>
        /// indexer
        /// </summary>
        public IProductInstance this[ProductInstanceIdentifier instanceID]
        {
            get
            {
                if(instanceID != null)
                    return (IProductInstance)_productInstanceCollection[instanceID.InstanceID.ToString()];
                else
                    return null;
            }
        }
		/// <summary>
		/// Gets or sets the flag used to determine if the collection preserves
		/// the order of the items in the shopping cart.
		/// </summary>
		public bool KeepCartInSequence
        {
            get
            {
                return _keepCartInOrder;
            }
            set
            {
                _keepCartInOrder = value;
            }
        }
		/// <summary>
		/// Get the cart index that should be used when the specified product
		/// is added to the shopping cart.
		/// </summary>
		/// <param name="instanceAddingProduct"></param>
		/// <returns>Cart index. -1 indicates that the product should be added to the end of
		/// the cart.</returns>
		public int CartIndexForInstance(IProductInstance instanceAddingProduct)
        {
            int nextCartIndex = -1;

            if (_keepCartInOrder)
            {
                int existingIndex = FindInstance(instanceAddingProduct);

                if (existingIndex > 0)
                {
                    for (int index = (existingIndex - 1); index >= 0; index--)
                    {
                        if (((IProductInstance)_productInstanceCollection[index]).Quantity > 0)
                        {
                            nextCartIndex = ((IProductInstance)_productInstanceCollection[index]).IndexOfProductInCart;
                            break;
                        }
                    }
                }
                else
                {
                    // It is the first instance in the collection in which case index of instance is what
                    // we want
                    nextCartIndex = existingIndex;
                }
            }

            return nextCartIndex;

        }
        #region ICheckpointObjectSupport Members
		/// <summary>
		/// Called by the checkpointing mechanism to give the ProductInstanceCollection the opportunity
		/// to prepare for checkpointing.
		/// </summary>
        public void PrepareForCheckpoint()
        {
            for (int index = 0; index < _productInstanceCollection.Count; index++)
            {
                ICheckpointObjectSupport supportObject = _productInstanceCollection[index] as ICheckpointObjectSupport;

                if (supportObject != null)
                    supportObject.PrepareForCheckpoint();
            }
        }
		/// <summary>
		/// Called by the checkpointing mechanism to give the ProductInstanceCollection the opportunity to:
		/// -Check that the ProductInstanceCollection is usable after being restored from a checkpoint file
		/// -Cleanup or release any resources that are left over from the restore
		/// <param name="session"></param>
		/// </summary>
		public void CheckpointRestoreSanityCheck(ISession session)
        {
            System.Collections.Generic.List<IProductInstance> productsToRemoveFromCollection = new System.Collections.Generic.List<IProductInstance>();
            for (int index = 0; index < _productInstanceCollection.Count; index++)
            {
                // Assume the item is a ICheckpointObjectSupport
                ICheckpointObjectSupport supportObject = _productInstanceCollection[index] as ICheckpointObjectSupport;
                ICheckpointRestoreCleanup cleanupObject = _productInstanceCollection[index] as ICheckpointRestoreCleanup;

                // 1. Do Cleanup first if present
                if (cleanupObject != null)
                {
                    cleanupObject.CleanupUnusedItems(session);
                    IProductInstance aProduct = _productInstanceCollection[index] as IProductInstance;
                    //Now that we have restored the products, a product whose inputs are all gone is left without items
                    if (aProduct != null)
                    {
                        if (aProduct.NumberOfItemsInProduct <= 0)
                        {
                            //Instances can't be removed while iterating, so record them and remove them after the loop
                            productsToRemoveFromCollection.Add(aProduct);
                        }
                        else if (supportObject != null)
                            supportObject.CheckpointRestoreSanityCheck(session);
                    }
                }
                else if (supportObject != null)
                    supportObject.CheckpointRestoreSanityCheck(session);
            }

            foreach (IProductInstance aProductToTrim in productsToRemoveFromCollection)
            {
                RemoveInstance(aProductToTrim);
                IDisposable disp = aProductToTrim as IDisposable;
                if (disp != null)
                {
                    disp.Dispose();
                }
            }

        }
        #endregion


    }
}
