using System;
using System.Collections.Specialized;
using System.Collections;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.RetailPlatform.Pricing
{

   //This class is locked to a bundle line item.  It is used differently than the PricingLineItem and exposes
   //a reduced interface that lists the parts of the ordered bundle.
   [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
   [System.Runtime.InteropServices.Guid("62294F44-4002-412b-AA6F-47C991605ACD")]
   internal class BundlePricingInfo : IBundlePricingInfo
   {
      public BundlePricingInfo(PricingLineItem _bundleLineItem)
      {
         m_bundleLineItem = _bundleLineItem;
         if (m_Log == null)
         {
            m_Log = new LoggingHelper("Pricing");
         }
         m_Log.Category = EventCategory.PaymentProcessing;
      }

      // The Business Object Factory - used to retrieve product bundle info.
      private static IBOFactory m_BOFactory = null;


      public int NumBundleParts
      {
         get
         {
            if (!m_bInitialized)
            {
               Init();
            }
            return m_arrBundlePartsPricingLineItems.Count;
         }
      }

      public void GetBundlePartLineItem(int nIndex, out string sProductIdentifier, out string sName, out int quantityOrdered, out int quantityDefinedForBundle)
      {
         if (!m_bInitialized)
         {
            Init();
         }

         if (nIndex < 0 || nIndex >= m_arrBundlePartsPricingLineItems.Count)
         {
            sProductIdentifier = null;
            sName = null;
            quantityOrdered = 0;
            quantityDefinedForBundle = 0;
            throw new ArgumentOutOfRangeException("nIndex", nIndex, "");
         }
         sProductIdentifier = (m_arrBundlePartsPricingLineItems[nIndex] as BundlePricingLineItem).id;
         sName = (m_arrBundlePartsPricingLineItems[nIndex] as BundlePricingLineItem).name;
         quantityOrdered = (m_arrBundlePartsPricingLineItems[nIndex] as BundlePricingLineItem).quantityOrdered;
         quantityDefinedForBundle = (m_arrBundlePartsPricingLineItems[nIndex] as BundlePricingLineItem).quantityDefinedForBundle;
      }

      // Contains sets of ProductBundle rows grouped by bundle id.
      // For performance, in case the same bundle is priced more than once we need to use a cache, as the lookup in the db
      // is somewhat expensive if done for each item.  Notice that hopefully most priced orders will have one instance of a
      // bundle being priced.
      private static HybridDictionary m_dBundleDefs = new HybridDictionary();

      //The following method initializes the object data that contains the basics
      //of what pricing cares about when the data bound to the PricingLineItem is a bundle.
      private void Init()
      {
         IRowCollection bo = null;
         int nBundleGroupId = -1;

         try
         {
            for (int c = 0; c < m_bundleLineItem.arrBundleGroupIds.Count; c++)
            {
               nBundleGroupId = (int)m_bundleLineItem.arrBundleGroupIds[c];
               // Get this group of rows - each group defines a bundle.
               ArrayList arrBundleGroup = (ArrayList)m_dBundleDefs[nBundleGroupId];
               if (arrBundleGroup == null)
               {
                  if (m_BOFactory == null)
                  {
                     m_BOFactory = new BOFactory();
                  }

                  bo = (m_BOFactory.GetBO("ProductBundleCollection") as IRowCollection);

                  IRow[] rows = null;
                  if (bo.IsGetAllRowsCollection)
                  {
                     rows = bo.FindRows("bundlegroupid = '" + nBundleGroupId.ToString() + "'", "productbundleindex");
                  }
                  else
                  {
                     // Notice all active or inactive rows have to be included, as this is a product info related thing, and
                     // the pricing engine wants to know about it even if it isn't active since the server action could make
                     // a change to active status of some row and we don't want to cause an error condition because the new
                     // status didn't have a row in the "base" data.
                     rows = bo.GetRows(true, "bundlegroupid = '" + nBundleGroupId.ToString() + "'", "productbundleindex");
                  }

                  // Set up all these product bundle items in a sorted order to make it easier to interpret in later operations
                  arrBundleGroup = new ArrayList();
                  for (int d = 0; d < rows.Length; d++)
                  {
                     arrBundleGroup.Add(new BundlePartDef((string)rows[d]["productidentifier"],
                                                                (int)rows[d]["quantity"],
                                                                (string)rows[d]["destination"]));
                  }
                  // Set up the new group.
                  m_dBundleDefs[nBundleGroupId] = arrBundleGroup;
               }

               // arrBundleGroup is a group of instances/rows in a ProductBundle table group that all share the same bundle id.
               // This section of code puts together pricing line items that really represent the ordered bundle parts
               // in m_arrBundlePartsPricingLineItems.
               for (int d = 0; d < arrBundleGroup.Count; d++)
               {
                  BundlePricingLineItem bundlePricingLineItem = new BundlePricingLineItem();
                  bundlePricingLineItem.id = ((BundlePartDef)arrBundleGroup[d]).productIdentifier;
                  bundlePricingLineItem.dest = ((BundlePartDef)arrBundleGroup[d]).dest;
                  bundlePricingLineItem.quantityDefinedForBundle = ((BundlePartDef)arrBundleGroup[d]).qty;
                  bundlePricingLineItem.tier = null;
                  bundlePricingLineItem.creativepricegroup = null;
                  bundlePricingLineItem.quantityOrdered = 0;

                  bool bTierAndCreativeIDsInitialized = false;
                  IBundleOrderedInfo bundleOrderedInfo = (m_bundleLineItem.arrBundleObjAccessor[c] as IBundleOrderedInfo);
                  for (int e = 0; e < bundleOrderedInfo.NumProducts; e++)
                  {
                     int nQuantity = 0;
                     string sId = null;
                     string sDest = null;
                     string sTier = null;
                     string sCreativePriceGroup = null;

                     nQuantity = bundleOrderedInfo.GetProductInfo(e, ref sId, ref sDest, ref sTier, ref sCreativePriceGroup);
                     if (String.Compare(sId, bundlePricingLineItem.id, true) == 0
                         && String.Compare(sDest, bundlePricingLineItem.dest, true) == 0)
                     {
                        //Sometimes when an ordered bundle was defined, multiple instances of the same product may have complex modifiers, but
                        //the modifiers may differ that a new bundle part entry will be in the ordered object for the same product.
                        //We'll just collect amounts together but for the tier and creativepricegroup to check we can only assure that if once
                        //we've set it the same thing is encountered consistently.
                        if ((bundlePricingLineItem.tier != sTier) || (bundlePricingLineItem.creativepricegroup != sCreativePriceGroup))
                        {
                           if (!bTierAndCreativeIDsInitialized)
                           {
                              bTierAndCreativeIDsInitialized = true;
                              bundlePricingLineItem.tier = sTier;
                              bundlePricingLineItem.creativepricegroup = sCreativePriceGroup;
                           }
                           else
                           {
                              string sMessage = String.Format("BundlePricingInfo init for bundle id \"{0}\", bundle product identifier \"{1}\" has multiple bundle "
                                                            + "parts for the same product identifier, which is fine, but their modifiers and/or creativepricegoup are not "
                                                            + "the same",
                                                              nBundleGroupId,
                                                              m_bundleLineItem.id);
                              m_Log.LogErr(sMessage);
                           }
                        }

                        bundlePricingLineItem.quantityOrdered += nQuantity;
                     }
                  }

                  m_arrBundlePartsPricingLineItems.Add(bundlePricingLineItem);
               }
               
               string sJunk = null;
               int nDummy = 0;

               // Read the name for each bundle part
               for ( int t = 0; t < m_arrBundlePartsPricingLineItems.Count; t++ )
               {
                  try
                  {
                     PricingData pd = PricingData.GetSingleton();
                     pd.GetDataAndPriceableItemForProd((m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).id,
                        (m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).dest,
                        (m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).tier,
                        (m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).creativepricegroup,
                        out (m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).name,
                        out sJunk, out nDummy);
                  }
                  catch (Exception)
                  {
                     // The Product row may have been deleted since it was looked up
                     (m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).name = (m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).id;
                  }

                  if ((m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).name == null
                      || (m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).name.Length == 0)
                  {
                     (m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).name = (m_arrBundlePartsPricingLineItems[t] as BundlePricingLineItem).id;
                  }
               }
            }
         }
         catch (System.SystemException exception)
         {
            string sMessage = String.Format("BundlePricingInfo class failed to init due to an error being caught while trying to get info about what was ordered for bundle id \"{0}\", bundle product identifier \"{1}\"",
                                  nBundleGroupId,
                                  m_bundleLineItem.id);
            m_Log.LogErr(sMessage);
            throw new Exception(sMessage, exception);
         }
         finally
         {
            if (null != bo)
            {
               bo.Dispose();
            }
         }

         m_bInitialized = true;
      }

      //Members
      private bool m_bInitialized;
      private PricingLineItem m_bundleLineItem; //No need for a ref count on this as the lifetime is directly controlled by the line
      //that the bundle info is hooked too.
      private ArrayList m_arrBundlePartsPricingLineItems = new ArrayList();
      private LoggingHelper m_Log;
   }

}
