using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    /// <summary>
    /// An asset map whose assets are sources already on the kiosk (e.g. the pictures a Wi-Fi device sent with its
    /// order): an asset ID is the local file of its source.
    /// </summary>
    public class AssetSourceMap : AssetMap
    {
        private readonly Dictionary<string, ISource> mSources;

        public AssetSourceMap(Dictionary<string, ISource> sources)
        {
            mSources = sources ?? new Dictionary<string, ISource>();
        }

        public override string Lookup(string assetID)
        {
            if (string.IsNullOrEmpty(assetID))
            {
                throw new ArgumentException("The assetID argument passed to AssetSourceMap.Lookup was null or empty", "assetID");
            }
            ISource source;
            if (!mSources.TryGetValue(assetID, out source) || source == null)
            {
                throw new ArgumentException(string.Format("No source in the asset source map where assetID = \"{0}\"", assetID), "assetID");
            }
            string fileName = !string.IsNullOrEmpty(source.CopiedFileName) ? source.CopiedFileName : source.OriginalFileName;
            if (string.IsNullOrEmpty(fileName))
            {
                throw new Exception(string.Format("The source of assetID = \"{0}\" has no file", assetID));
            }
            return fileName;
        }
    }
}
