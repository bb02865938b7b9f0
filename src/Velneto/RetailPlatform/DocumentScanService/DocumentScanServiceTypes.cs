using System;

namespace Velneto.RetailPlatform.DocumentScanService
{
	/// <summary>
	/// The document scanner as its screens use it: a scan task under the device's lock (cookie), its streak filter, and the
	/// files it scanned added as sources.
	/// </summary>
	public interface IDocumentScanCaptureDevice
	{
		bool StartScanTask(int cookie);
		bool StopScanTask(int cookie);
		bool SetStreakFilter(int cookie, bool enabled);
		bool SetStreakAggressiveness(int cookie, int aggressiveness);
		int AddFile(string filename);
		bool LockedByMe();
	}

	/// <summary>
	/// What a scan task tells: each page scanned (its file), its end and its errors.
	/// </summary>
	public interface IDocumentScanCaptureEvents
	{
		event PageEndedHandler PageEnded;
		event TaskEndedHandler TaskEnded;
		event TaskErrorHandler TaskError;
	}

	public delegate void TaskStartedHandler();
	public delegate void TaskEndedHandler();
	public delegate void PageEndedHandler(string fileName);
	public delegate void TaskErrorHandler(ErrorCode errorCode);

	/// <summary>
	/// The errors the scanner server reports for a scan task (OnTaskError's number).
	/// </summary>
	public enum ErrorCode
	{
		NoPicture = 1,
		SCANERROR_PAPER_JAM = 2,
		SCANERROR_LAMP_ON_DURING_CALIBRATION = 3,
		SCANERROR_OUT_OF_FOCUS_DURING_CALIBRATION = 4,
		PictureNotFound = NoPicture
	}

	/// <summary>
	/// The scanner server's state of its device.
	/// </summary>
	public enum RemoteDeviceStatusCode
	{
		OK = 0,
		NotReady = 1,
		Unavailable = 2
	}

	/// <summary>
	/// The client's side of a scan task, which the scanner server calls back: task started, page ended (its file), task ended,
	/// task error, and a ping to see that the client is still there.
	/// </summary>
	public interface IClientCallbackSink
	{
		void OnTaskStarted();
		void OnPageEnded(string filename);
		void OnTaskEnded();
		void OnTaskError(int error);
		bool OnPing(string msg);
	}

	/// <summary>
	/// The parameters of a scan task, sent to the scanner server: the folder the pages go to and the device's settings.
	/// </summary>
	[Serializable]
	public class ScanParameterInfo
	{
		public string _WorkingFolder;
		public int _CameraSide;
		public int _PixelType;
		public int _DocType;
		public int _MediaType;
		public int _Resolution;
		public int _JpgQuality;
		public float _ImageRotation;
		public int _StreakFilter;
		public int _StreakAggressiveness;
		public string _DosDevice;
		public string _HardwareId;
		public string _KDSName;
		public string _KDSProductFamily;
		public string _KDSProfile;

		public ScanParameterInfo(string workingFolder, int cameraSide, int pixelType, int docType, int mediaType, int resolution, int jpgQuality,
			float imageRotation, int streakFilter, int streakAggressiveness, string dosDevice, string hardwareId, string kdsName,
			string kdsProductFamily, string kdsProfile)
		{
			_WorkingFolder = workingFolder;
			_CameraSide = cameraSide;
			_PixelType = pixelType;
			_DocType = docType;
			_MediaType = mediaType;
			_Resolution = resolution;
			_JpgQuality = jpgQuality;
			_ImageRotation = imageRotation;
			_StreakFilter = streakFilter;
			_StreakAggressiveness = streakAggressiveness;
			_DosDevice = dosDevice;
			_HardwareId = hardwareId;
			_KDSName = kdsName;
			_KDSProductFamily = kdsProductFamily;
			_KDSProfile = kdsProfile;
		}
	}
}
