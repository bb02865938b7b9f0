/*
 * Holds a local file's path and its assigned asset ID, and builds from them the AssetType entry
 * that describes the file in order XML. CreateAssetItem names and classifies the file through
 * TargetFileName, which joins the ID to the source file's extension, so AssetID should be set
 * before it is called.
 */
using System.IO;
using System;
using Velneto.RetailPlatform.ISIXML;

namespace SampleCRIBClient {
	public class Asset {
		
		string mPath;
		string mAssetID;
		Boolean mAssetAlreadyOptimized;

		#region Constructors
		public Asset(string path) {
			mPath = path;
		}
		#endregion

		#region Properties
		public string Path {
			get { return mPath; }
		}
		
		public string FileName {
			get { return System.IO.Path.GetFileName(mPath); }
		}

		public string AssetID {
			get { return mAssetID; }
			set { mAssetID = value; }
		}

		public Boolean AssetAlreadyOptimized {
			get { return mAssetAlreadyOptimized; }
			set { mAssetAlreadyOptimized = value; }
		}
		#endregion

		#region CreateAssetItem
		/// <summary>Generate an AssetItem instance for this local instance.  It
		/// provides the AssetID, the type of asset and the TargetFileName.
		/// </summary>
		public AssetType CreateAssetItem() {
			AssetType asset = new AssetType();

			asset.AssetID = mAssetID;
			asset.TypeOfAsset = new AssetTypeTypeOfAsset();
			// Matching ignores case through ToLower, so "Asset_0.JPG" yields ".jpg" and IMAGE,
			// while an unlisted extension such as ".png" falls to OTHER.
			switch (System.IO.Path.GetExtension(TargetFileName).ToLower()) {
			case ".bmp":
			case ".jpeg":
			case ".tif":
			case ".tiff":
			case ".jpg":
				asset.TypeOfAsset.Value = "IMAGE"; break;
			case ".avi":
			case ".mov":
			case ".mpeg":
			case ".mpg":
			case ".wmv":
				asset.TypeOfAsset.Value = "VIDEO"; break;
			case ".mp3":
			case ".wav":
				asset.TypeOfAsset.Value = "AUDIO"; break;
			default:
				asset.TypeOfAsset.Value = "OTHER"; break;
			}
			asset.AssetURL = new AssetTypeAssetURL[1];
			asset.AssetURL[0] = new AssetTypeAssetURL();
			asset.AssetURL[0].URL = TargetFileName;
			// Only assets flagged as already optimized get a single manipulation entry, with
			// operation "KPT".
			if (AssetAlreadyOptimized) {
				asset.AppliedAssetManipulation = new AssetTypeAppliedAssetManipulation[1];
				asset.AppliedAssetManipulation[0] = new AssetTypeAppliedAssetManipulation();
				asset.AppliedAssetManipulation[0].TypeOfOperation = "KPT";
			}
			return asset;
		}

		public string TargetFileName {
			// Example: ID "Asset_3" with path "C:\pics\a.jpeg" gives "Asset_3.jpeg".
			get { return mAssetID + System.IO.Path.GetExtension(FileName); }
		}
        #endregion
    }

}
