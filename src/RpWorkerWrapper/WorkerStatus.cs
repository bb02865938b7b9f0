namespace RpWorkerWrapper
{
	/// <summary>
	/// The status numbers that a worker component hands back as DoTask's reason (the wrapper's own numbering,
	/// the same as WorkerMessageNo's).
	/// </summary>
	public enum WorkerStatus
	{
		iERROR = WorkerMessageNo.EFGeneralError,
		iNOTINITIALIZED = WorkerMessageNo.ESOldPlatformNotInitialized
	}
}
