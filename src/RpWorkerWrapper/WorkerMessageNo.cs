namespace RpWorkerWrapper
{
	/// <summary>
	/// The reason numbers that a worker component hands back to the server, with DoTask's reason or
	/// IWorkerCB.TaskComplete, when a task does not succeed.
	/// </summary>
	public static class WorkerMessageNo
	{
		public const int EFSuccess = 0;
		public const int EFGeneralError = 1;
		public const int ESOldPlatformNotInitialized = 2;
		public const int ESPWorkerCancelledJob = 3;
		public const int ESPWorkerFailedJob = 4;
	}
}
