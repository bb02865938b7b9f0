namespace Microsoft.ApplicationBlocks.UIProcess
{
	public enum ViewChange
	{
		AcceptShow,
		RejectShow
	}
}
