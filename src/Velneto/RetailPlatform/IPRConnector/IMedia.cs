/*
 * Read-only view of one media item, with metadata, and resources reached by index through
 * GetResource.
 */
using System;

namespace Velneto.RetailPlatform.IPRConnector
{
	public interface IMedia
	{
		string ID { get; }

		string Title { get;  }

		string Description { get;  }

		DateTime CreationTime { get;  }

		int ResourceCount { get;  }

		string OwnerID { get;  }

		IMediaResource GetResource(int index);
	}
	
}
