namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Specifies the mode the application cache uses to expire cached items.
	/// </summary>
	public enum CacheExpirationMode
	{
		/// <summary>
		/// Indicates that a cached item should expire at a specified date.
		/// </summary>
		Absolute = 1,
		/// <summary>
		/// Indicates that a cached item should expire after a certain amount of time has elapsed since the item was last accessed.
		/// </summary>
		Sliding = 2,
		/// <summary>
		/// Indicates that a cached item should not expire.
		/// </summary>
		None = 3
	};
}
