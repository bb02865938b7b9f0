
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
	public interface IScanImageSource : IImageSource
	{
        /// <summary/>
        event DataCaptureEventHandler DataCaptureEvent;
        /// <summary/>
        bool HasHiResData { get; }
        /// <summary/>
        void PerformHiResScan(bool bWriteToDisk, int nOrderID);
        /// <summary/>
        void ScanToDisk(string filename);
	}
    /// <summary/>
    public interface IScanImageSource2 : IScanImageSource, IImageSource
    {
        /// <summary/>
        void PerformHiResScan(bool bWriteToDisk, int nOrderID, float scanResolution);
    }
}
