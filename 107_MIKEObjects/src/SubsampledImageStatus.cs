namespace Velneto.PM.MIKEObjects {
	public enum SubsampledImageStatus {
		SubsampledImageNotStarted = 0,
		SubsampledImageReady = 1,
		SubsampledImageFailed = 2,
		SubsampledImageInProcess = 3,
		SubsampledImageInvalidated = 4
	}
}
