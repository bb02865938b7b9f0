using System;

namespace Velneto.RetailPlatform.IPRConnector
{
	/// <summary>
	/// This is an interface IPR's native photo object.
	/// </summary>
	public interface IPhoto : IMedia
	{
		int OriginalWidth { get;  }

		int OriginalHeight { get;  }

		DateTime CaptureTime { get; }
	}

}
