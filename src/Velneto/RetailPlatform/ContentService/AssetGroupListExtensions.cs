/*
 * Builds asset groups from a storage folder: one group from an Assets.xml directly inside it, then
 * one group per subdirectory in sorted order. Each group's assets come from the AssetInfo list
 * Load extension, given the same resolution and language.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Velneto.RetailPlatform.ContentService
{
	public static class AssetGroupListExtensions
	{
		public static void Load(this List<AssetGroup> list, string contentIdentifier, string contentClass, string storageLocation, Resolution res, Language? language = null)
		{
		    // A missing folder leaves the list unchanged.
		    if (!Directory.Exists(storageLocation))
		        return ;

			string loadLocation = Path.Combine(storageLocation, "Assets.xml");
		    if (File.Exists(loadLocation))
			{
				List<AssetInfo> assets = new List<AssetInfo>();
				assets.Load(loadLocation, res, language);
                list.Add(new AssetGroup
		        {
		            AssetInfos = assets.ToArray()
		        });
			}

            string[] subDirectories = Directory.GetDirectories(storageLocation);
			Array.Sort(subDirectories);
			if (subDirectories != null && subDirectories.Length > 0)
			{
				foreach (var dir in subDirectories)
				{
					List<AssetInfo> assets = new List<AssetInfo>();
					// Unlike the root folder, each subdirectory adds a group whether or not its
					// Assets.xml exists, unless loading throws.
					assets.Load(Path.Combine(dir, "Assets.xml"), res, language);
					list.Add(
						new AssetGroup
						{
						    AssetInfos = assets.ToArray()
						});
				}
			}
		}
	}
}
