/*
 * Orders destination ids by a configured sort order for their media type, then by destination id.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.MITETEC.Helpers
{
	public class DestinationComparer : Comparer<string>
	{
		private const string ServiceLevelHelperKey = "ServiceLevelHelperPrivate\\MediaTypeSortOrder";

		public override int Compare(string destination1, string destination2)
		{
			string mediaType1 = DestinationMgr.Mgr.GetPropertyForDestination(destination1, "MediaType");
			string mediaType2 = DestinationMgr.Mgr.GetPropertyForDestination(destination2, "MediaType");

			int mediaSortOrder1 = 0;
			int mediaSortOrder2 = 0;

			if (mediaType1 != null)
			{
				// Media types are lowercased to form the config key; a missing type or key sorts
				// as 0.
				mediaSortOrder1 = Cfg.GetInt(ServiceLevelHelperKey, mediaType1.ToLower(), 0);
			}

			if (mediaType2 != null)
			{
				mediaSortOrder2 = Cfg.GetInt(ServiceLevelHelperKey, mediaType2.ToLower(), 0);
			}

			// Equal orders fall back to the ids, so "B" and "A" at order 2 put "A" first.
			if (mediaSortOrder1 == mediaSortOrder2 && destination1 != destination2)
			{
				return destination1.CompareTo(destination2);
			}

			return mediaSortOrder1.CompareTo(mediaSortOrder2);

		}
	}
}
