namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Usage requirements:
	/// 
	/// EditHelperOriginalState-related edit graph state can only be set during a roundtrip
	/// IN and back OUT (through Archive Item BOs - typically).  For all remaining IN cases,
	/// these members are already initialized and ready for use.
	/// 
	/// This is done so we only need to do one pass over the editgraph to determine this
	/// and each helper can track it's own differences.
	/// 
	/// In practice, these rules mean that editgraphs outside of a roundtrip (including on the client side)
	/// should be used without checks at all!
	/// </summary>
	public enum EditHelperOriginalState
	{
		NonExistent,
		InChain,
		NotInChain
	}
}
