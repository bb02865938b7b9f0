using System;

namespace Microsoft.ApplicationBlocks.UIProcess.Exceptions
{
	/// <summary>
	/// Thrown by the UIP block when its configuration is wrong (unknown graph,
	/// view, controller or type) or a navigate value leads nowhere.
	/// </summary>
	[Serializable]
	public class UIPException : ApplicationException
	{
		public UIPException(string message) : base(message)
		{
		}

		public UIPException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
