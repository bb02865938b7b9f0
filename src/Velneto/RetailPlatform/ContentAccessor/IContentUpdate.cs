using System;

namespace Velneto.RetailPlatform.ContentAccessor
{
	internal interface IContentUpdate
	{
		//  'OnTheWay' is an internal flag used for determining whether a callback has been set for an
		//  asynchronous operation.
		Boolean OnTheWay { get; set; }
    }
}
