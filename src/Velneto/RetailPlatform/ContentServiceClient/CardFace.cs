/*
 * Turns a list of service asset records into a face holding client AssetInfo objects, each
 * converted by the AssetInfo constructor in list order.
 */
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    [Serializable()]
    public class CardFace: ICardFace
    {
        private List<IAssetInfo> mAssetInfos;

        public CardFace()
        {
            
        }

        public CardFace(List<ContentService.ServiceRef.AssetInfo> srAssetInfos)
        {
            // Adds through the AssetInfos getter, which creates the list on first use; an empty
            // input leaves an empty list, and a null input throws here.
            foreach (ContentService.ServiceRef.AssetInfo assetinfo in srAssetInfos)
            {
                AssetInfos.Add(new AssetInfo(assetinfo) as IAssetInfo);
            }
        }

        public List<IAssetInfo> AssetInfos
        {
            get
            {
                if (mAssetInfos == null)
                {
                    mAssetInfos = new List<IAssetInfo>();
                }
                return mAssetInfos;
            }
            set { mAssetInfos = value; }
        }
    }
}
