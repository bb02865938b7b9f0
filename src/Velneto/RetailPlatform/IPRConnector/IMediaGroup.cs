/*
 * Read-only metadata for a group of media items, which callers can also enumerate item by item.
 */
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.IPRConnector
{
	public interface IMediaGroup : IEnumerable<IMedia>
	{
		string ID { get; }

		string Title { get;  }

		string Description { get;  }

		DateTime CreationTime { get;  }

		int MediaCount { get;  }

		string OwnerID { get;  }

		string OwnerName { get;  }
		
	}

}
