/*
 * Resolves asset IDs to local file paths through an XML asset map named AssetMap.xml that sits in
 * the order folder next to the assets. The public constructor normalizes the folder path, checks
 * that the map file exists and attaches an XmlDocConfigSet definition pointing at it. Lookup reads
 * the ID's value from the "AssetMap" section and prefixes the folder. Every bad input or entry
 * raises an exception rather than returning null. With the protected constructor, the map stays
 * null, so the base Lookup always throws.
 */
using System;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class AssetMap
    {
        private XmlDocConfigSet mAssetMap;
        private string mFolder;

        /// <summary>
        /// An asset map whose assets are not files of an order folder (AssetSourceMap).
        /// </summary>
        protected AssetMap()
        {
        }

        /// <summary>
        /// Construct a new AssetMap
        /// </summary>
        /// <param name="folder">The folder that contains the asset map and the assets themselves</param>
        public AssetMap(string folder)
        {
            // The trailing backslash lets plain concatenation build paths: "C:\orders\42" becomes
            // "C:\orders\42\", so the map is "C:\orders\42\AssetMap.xml".
            mFolder = PathWithTrailingSeparator(folder);
            ConfigSetDef def = new ConfigSetDef();
            def.Access = "Full";
            def.Location = mFolder + "AssetMap.xml";
            def.Name = "AssetMap";
            def.Options = null;
            def.SetType = "Xml";
            // The check runs before any config set is created, so a map-less folder fails at
            // construction and not at the first lookup.
            if (!File.Exists(def.Location))
            {
                throw new System.IO.FileNotFoundException("Could not find file that maps asset IDs to local file names", def.Location);
            }
            mAssetMap = new XmlDocConfigSet();
            mAssetMap.Definition = def;
        }

        /// <summary>
        /// Return the local file path that corresponds to a given asset ID, as specifed in the asset map
        /// </summary>
        /// <param name="assetID"></param>
        public virtual string Lookup(string assetID)
        {
            if (assetID == null)
            {
                throw new System.ArgumentNullException("assetID", string.Format("The assetID argument passed to AssetMap.Lookup was null (input folder = \"{0}\")",mFolder));                
            }
            if (assetID.Length == 0)
            {
                throw new System.ArgumentOutOfRangeException("assetID", string.Format("The assetID argument passed to AssetMap.Lookup was an empty string (input folder = \"{0}\")",mFolder));
            }
            if (mAssetMap == null)
            {
                throw new NullReferenceException(string.Format("AssetMap.Lookup was called, but there is no asset map in input folder = \"{0}\"",mFolder));
            }
            string fileName = null;
            try
            {
                fileName = mAssetMap.GetValue("AssetMap", assetID);
            }
            catch (Exception e)
            {
                // Any GetValue failure, including an absent key, is rethrown as an
                // ArgumentException that keeps the original as its inner exception.
                throw new ArgumentException(string.Format("No entry in asset map for input folder = \"{0}\" where assetID = \"{1}\"",mFolder,assetID), "assetID", e);
            } 
            if (fileName == null)
            {
                throw new System.Exception(string.Format("Null entry in asset map for input folder = \"{0}\" where assetID = \"{1}\"",mFolder,assetID));
            }
            if (fileName.Length == 0)
            {
                throw new System.Exception(string.Format("Empty string entry in asset map for input folder = \"{0}\" where assetID = \"{1}\"",mFolder,assetID));
            }
            // The map value is taken as relative to the folder: "img1.jpg" gives
            // "C:\orders\42\img1.jpg".
            return (mFolder + fileName);
        }

        private string PathWithTrailingSeparator(string s)
        {
            // A null or empty folder becomes a single backslash, so the map path is
            // "\AssetMap.xml".
            if (s == null) { return "\\"; }
            if (s.Length == 0) { return "\\"; }
            if (s[s.Length - 1] != '\\') { return s + '\\'; }
            return s;
        }
    }
}
