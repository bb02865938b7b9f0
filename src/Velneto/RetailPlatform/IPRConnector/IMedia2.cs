/*
 * Exposes a media item's resources as one whole list instead of by index.
 */
using System.Collections.Generic;

namespace Velneto.RetailPlatform.IPRConnector
{
	public interface IMedia2
	{
		List<IMediaResource> Resources { get; }
		
	}

}
