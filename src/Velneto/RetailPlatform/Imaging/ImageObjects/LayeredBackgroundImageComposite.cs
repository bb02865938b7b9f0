/*
 * Wraps a LayeredCompositeEditor and forwards layer, rendering, summary and order-conversion calls
 * to it. It adds one rule of its own: when a map of supported layer types is set, adding or
 * inserting a layer whose Name is not a key of that map throws InvalidLayerTypeException and never
 * reaches the editor. The editor holds the background and the layer list, so this class keeps no
 * layer state of its own besides that map.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Implementation of ILayeredComposite
	/// </summary>
	[Serializable]
	public class LayeredBackgroundImageComposite : ILayeredComposite, IRenderable, ISummarize, IConvertLayeredObject
	{
		/// <summary>
		/// NonSerialized, so a deserialized instance has a null map and accepts layers of any name
		/// until the map is set again.
		/// </summary>
		[NonSerialized]
		Dictionary<string, string> mSupportedLayerTypes;
		public Dictionary<string, string> SupportedLayerTypes
		{
			get { return mSupportedLayerTypes; }
			set { mSupportedLayerTypes = value; }
		}


		/// <summary>
		/// Reads and writes the editor's background directly, so this object and its editor always
		/// agree on it.
		/// </summary>
		public ILayeredBackground Background
		{
			get { return mCompositeEditor.Background; }
			set { mCompositeEditor.Background = value; }
		}

		#region ILayeredComposite Members


		/// <summary>
		/// Implementation of ILayeredComposite.Clone
		/// </summary>
		/// <returns></returns>
		public ILayeredComposite Clone()
		{
			LayeredBackgroundImageComposite e = new LayeredBackgroundImageComposite();
			// Only the editor is cloned. Layers added to the copy do not touch the original, as
			// far as the editor's Clone keeps them apart.
			e.mCompositeEditor = (LayeredCompositeEditor)mCompositeEditor.Clone();
			// The map is a reference type and is shared, not copied, so changing its entries
			// changes both composites.
			e.mSupportedLayerTypes = this.mSupportedLayerTypes;
			return e;
		}


		/// <summary>
		/// Created with the object, so every forwarding member has an editor from the start.
		/// </summary>
		private LayeredCompositeEditor mCompositeEditor = new LayeredCompositeEditor();


		#region Layers

		#region Adding


		/// <summary>
		/// Implementation of ILayeredComposite.AddLayeredObject
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public bool AddLayeredObject(ILayeredObject obj)
		{
			String layerType = obj.Name;

			// Only the keys are checked and the values are never read. A null map turns the check
			// off, so a layer named "Text" passes with no map but throws if the map lacks "Text".
			if (mSupportedLayerTypes == null || mSupportedLayerTypes.ContainsKey(layerType))
			{
				return mCompositeEditor.AddLayeredObject(obj);
			}
			else
			{
				// The type check throws, so a false return can only come from the editor.
				throw new InvalidLayerTypeException("LayeredBackgroundImageComposite", 
                    "AddLayeredObject", layerType);
			}
		}

		#endregion

		#region Getting


		/// <summary>
		/// Implementation of ILayeredComposite.GetLayeredObject
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public ILayeredObject GetLayeredObject(int index)
		{
			// Two overloads: this one maps an index to a layer, and the next one maps a layer to
			// its index.
			return mCompositeEditor.GetLayeredObject(index);
		}

		/// <summary>
		/// Implementation of ILayeredComposite.GetLayeredObject
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int GetLayeredObject(ILayeredObject obj)
		{
			return mCompositeEditor.GetLayeredObject(obj);
		}
		#endregion

		#region Inserting


		/// <summary>
		/// Implementation of ILayeredComposite.InsertLayeredObject
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool InsertLayeredObject(ILayeredObject obj, int index)
		{
			String layerType = obj.Name;

			// Same name filter as AddLayeredObject, checked before the index is passed on.
			if (mSupportedLayerTypes == null || mSupportedLayerTypes.ContainsKey(layerType))
			{
				return mCompositeEditor.InsertLayeredObject(obj, index);
			}
			else
			{
				throw new InvalidLayerTypeException("LayeredBackgroundImageComposite", "InsertLayeredObject", layerType);
			}

		}

		#endregion

		#region General Layer Handling & Status

		/// <summary>
		/// Implementation of ILayeredComposite.LayeredObjectCount
		/// </summary>
		public int LayeredObjectCount
		{
			get
			{
				return mCompositeEditor.LayeredObjectCount;
			}
		}

		#endregion

		#region Moving
		/// <summary>
		/// Implementation of ILayeredComposite.MoveLayeredObject
		/// </summary>
		/// <param name="objectIndex"></param>
		/// <param name="numLayersToMove"></param>
		/// <returns></returns>
		public bool MoveLayeredObject(int objectIndex, int numLayersToMove)
		{
			// How far and in which direction numLayersToMove moves a layer is up to the editor.
			return mCompositeEditor.MoveLayeredObject(objectIndex, numLayersToMove);
		}
		#endregion

		#region Removing
		/// <summary>
		/// Implementation of ILayeredComposite.RemoveLayeredObject
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool RemoveLayeredObject(int index)
		{
			return mCompositeEditor.RemoveLayeredObject(index);
		}

		/// <summary>
		/// Implementation of ILayeredComposite.RemoveLayeredObjects
		/// </summary>
		/// <returns></returns>
		public bool RemoveLayeredObjects()
		{
			return mCompositeEditor.RemoveLayeredObjects();
		}

		#endregion

		#endregion

		/// <summary>
		/// Implementation of ILayeredComposite.GetChain
		/// </summary>
		/// <param name="colorSpace"></param>
		/// <param name="res"></param>
		/// <param name="editExclusions"></param>
		/// <returns></returns>
		public Velneto.RetailPlatform.Imaging.Transforms.ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
		{
			// The transform chain is built wholly by the editor from the color space, resolution
			// and exclusion list.
			return mCompositeEditor.GetChain(colorSpace, res, editExclusions);
		}

		/// <summary>
		/// Implementation of ILayeredComposite.GetImage
		/// </summary>
		/// <param name="maxSize"></param>
		/// <returns></returns>
		public Image GetImage(uint maxSize)
		{
			return mCompositeEditor.GetImage(maxSize);
		}

		/// <summary>
		/// Implementation of ILayeredComposite.SuppliesChain
		/// </summary>
		public bool SuppliesChain
		{
			get
			{
				return mCompositeEditor.SuppliesChain;
			}
		}

		/// <summary>
		/// Implementation of ILayeredComposite.GetSummary
		/// </summary>
		/// <param name="indent"></param>
		/// <returns></returns>
		public string GetSummary(int indent)
		{
			return mCompositeEditor.GetSummary(indent);
		}

		#endregion



		#region IConvertLayeredObject Members

		public IBusinessObj AddLayeredObjectToOrder(IBusinessObj order, IBusinessObj product, IBusinessObj layeredObj, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// Order conversion goes to the editor, and err is set by it.
			return mCompositeEditor.AddLayeredObjectToOrder(order, product, layeredObj, check, out err);
		}

		#endregion

        #region Implementation of ICachedBOManagerHost
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
			// Forwards the flag unchanged, so the editor decides whether upstream objects are also
			// told to drop cached references.
			mCompositeEditor.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
        }
        #endregion
    }
}
