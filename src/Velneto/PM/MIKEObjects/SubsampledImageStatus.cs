namespace Velneto.PM.MIKEObjects {
	public enum SubsampledImageStatus {
		SubsampledImageNotStarted = 0,
		SubsampledImageReady = 1,
		SubsampledImageFailed = 2,
		SubsampledImageInProcess = 3,
		SubsampledImageInvalidated = 4,
		SubsampledImageNeeded = SubsampledImageNotStarted	// the movie DVD product's spelling: no subsampled picture made yet
	}
}
